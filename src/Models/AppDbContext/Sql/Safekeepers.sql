-- Safekeepers (lockers): an sk_safekeepers row (type sk_safekeeper_types) with the mon_stations row of the
-- same id (name, SN, library; station type 4). Vendings (station type 7) are sk_safekeepers rows too: the
-- lists here take the station type as a last argument, 4 unless given, so the vendings' functions call
-- them with 7. Keepings are sk_storage_cells; orders sk_orders (states sk_order_states, books
-- sk_order_bodies); reader and administrator events sk_histories and sk_history_masters (events
-- sk_event_types); administrators are the owner's cards sk_masters_rfids, bound to lockers in
-- sk_safekeepers_masters_rfids. Periods are whole days: p_date_start and p_date_end are inclusive.

-- True when the locker (or vending) is in a library of the owner.
CREATE OR REPLACE FUNCTION public.sk_safe_keeper_owned(p_safe_keeper_id uuid, p_owner_id uuid)
RETURNS boolean
LANGUAGE sql STABLE AS $$
    SELECT EXISTS (SELECT 1 FROM public.sk_safekeepers k
                   JOIN public.mon_stations s ON s.id = k.id
                   JOIN public.lib_libraries l ON l.id = s.library_id
                   WHERE k.id = p_safe_keeper_id AND l.owner_id = p_owner_id);
$$;

CREATE OR REPLACE FUNCTION public.web_safe_keepers_types_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.sk_safekeeper_types t ORDER BY t.id;
$$;

CREATE OR REPLACE FUNCTION public.web_safe_keepers_orders_states_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.sk_order_states t ORDER BY t.id;
$$;

-- The owner's lockers (of one library when p_library_id is given) that are not deleted.
CREATE OR REPLACE FUNCTION public.web_safe_keepers_get(p_library_id uuid, p_owner_id uuid,
                                                       p_station_type_id integer DEFAULT 4)
RETURNS TABLE (id uuid, name text, sn text, library_id uuid, library_name text, safe_keeper_type_id integer,
               safe_keeper_type_name text, date_created timestamp, cells_count integer, cells_state bigint,
               ip_address text, cell_shift integer, parent_id uuid, controller_ip text, is_new_keeper boolean,
               storage_time integer)
LANGUAGE sql STABLE AS $$
    SELECT k.id, s.name, s.sn, s.library_id, l.name, k.safe_keeper_type_id, t.name, k.date_created, k.cells_count,
           k.cells_state, k.ip_address, k.cell_shift, k.parent_id, k.controller_ip, k.is_new_keeper, k.storage_time
    FROM public.sk_safekeepers k
    JOIN public.mon_stations s ON s.id = k.id
    JOIN public.lib_libraries l ON l.id = s.library_id
    LEFT JOIN public.sk_safekeeper_types t ON t.id = k.safe_keeper_type_id
    WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR s.library_id = p_library_id)
      AND s.station_type_id = p_station_type_id AND NOT k.is_deleted
    ORDER BY s.name, k.id;
$$;

-- What the cells of the owner's locker hold now: the open keepings (date_open is when the thing was
-- put in) and the orders that name a cell (date_open is the order's date), by cell.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_info_get(p_safe_keeper_id uuid, p_owner_id uuid)
RETURNS TABLE (cell_number integer, storage_cell_id integer, reader_rfid text, reader_fio text, date_open timestamp,
               order_id integer, order_number text, order_state_id integer, order_state_name text)
LANGUAGE sql STABLE AS $$
    SELECT r.*
    FROM (SELECT c.cell_no, c.id, c.reader_rfid, c.reader_fio, c.date_open, NULL::integer, NULL::text, NULL::integer,
                 NULL::text
          FROM public.sk_storage_cells c
          WHERE c.safe_keeper_id = p_safe_keeper_id AND c.date_close IS NULL
          UNION ALL
          SELECT o.cell_number, NULL, o.reader_rfid, o.reader_fio, o.date_created, o.id, o.number, o.state_id, t.name
          FROM public.sk_orders o
          LEFT JOIN public.sk_order_states t ON t.id = o.state_id
          WHERE o.safe_keeper_id = p_safe_keeper_id AND o.cell_number IS NOT NULL) r
    WHERE public.sk_safe_keeper_owned(p_safe_keeper_id, p_owner_id)
    ORDER BY 1, 5;
$$;

-- The orders of the owner's lockers (of one library when p_library_id is given; of every kind when
-- p_station_type_id is null; only p_order_id when given) created in the period, searched in number,
-- reader, state, locker, library and creator, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_safe_keepers_orders_get(p_library_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                              p_date_end timestamp, p_search_string text,
                                                              p_sort_id integer, p_sort_direction integer,
                                                              p_rows_on_page integer, p_rows_offset integer,
                                                              p_station_type_id integer DEFAULT 4,
                                                              p_order_id integer DEFAULT NULL)
RETURNS TABLE (id integer, date_created timestamp, number text, cell_number integer, reader_rfid text,
               state_name text, safe_keeper_id uuid, reader_fio text, login_last_name text, login_first_name text,
               login_second_name text, safe_keeper_name text, library_id uuid, library_name text, state_id integer,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT o.id, o.date_created, o.number, o.cell_number, o.reader_rfid, t.name AS state_name, o.safe_keeper_id,
                 o.reader_fio, a.last_name, a.first_name, a.second_name, s.name AS safe_keeper_name, s.library_id,
                 l.name AS library_name, o.state_id
          FROM public.sk_orders o
          JOIN public.mon_stations s ON s.id = o.safe_keeper_id
          JOIN public.lib_libraries l ON l.id = s.library_id
          LEFT JOIN public.sk_order_states t ON t.id = o.state_id
          LEFT JOIN public.auth_logins a ON a.id = o.login_id
          WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR s.library_id = p_library_id)
            AND (p_station_type_id IS NULL OR s.station_type_id = p_station_type_id)
            AND (p_order_id IS NULL OR o.id = p_order_id)
            AND (p_date_start IS NULL OR o.date_created::date >= p_date_start::date)
            AND (p_date_end IS NULL OR o.date_created::date <= p_date_end::date)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', o.number, o.reader_rfid, o.reader_fio, t.name, s.name, l.name, a.last_name,
                              a.first_name, a.second_name) ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.date_created)
                  WHEN 3 THEN rank() OVER (ORDER BY r.number)
                  WHEN 4 THEN rank() OVER (ORDER BY r.cell_number)
                  WHEN 5 THEN rank() OVER (ORDER BY r.reader_rfid)
                  WHEN 6 THEN rank() OVER (ORDER BY r.state_name)
                  WHEN 7 THEN rank() OVER (ORDER BY r.safe_keeper_id)
                  WHEN 8 THEN rank() OVER (ORDER BY r.reader_fio)
                  WHEN 9 THEN rank() OVER (ORDER BY r.last_name)
                  WHEN 10 THEN rank() OVER (ORDER BY r.first_name)
                  WHEN 11 THEN rank() OVER (ORDER BY r.second_name)
                  WHEN 12 THEN rank() OVER (ORDER BY r.safe_keeper_name)
                  WHEN 13 THEN rank() OVER (ORDER BY r.library_id)
                  WHEN 14 THEN rank() OVER (ORDER BY r.library_name)
                  WHEN 15 THEN rank() OVER (ORDER BY r.state_id)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- One order of the owner's lockers or vendings.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_order_info_get(p_order_id integer, p_owner_id uuid)
RETURNS TABLE (id integer, date_created timestamp, number text, cell_number integer, reader_rfid text,
               state_name text, safe_keeper_id uuid, reader_fio text, login_last_name text, login_first_name text,
               login_second_name text, safe_keeper_name text, library_id uuid, library_name text, state_id integer,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.web_safe_keepers_orders_get(NULL, p_owner_id, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL,
                                                     p_order_id)
    WHERE p_order_id IS NOT NULL;
$$;

-- p_operation 1 adds an order of p_login_id (the creator), 2 changes the order p_id and 0 deletes it
-- (its books go with it: sk_order_bodies cascades), each only on a locker of the login's owner;
-- p_result returns the order's id, unchanged when nothing matched.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_order_modify(p_operation integer, p_id integer, p_number text,
                                                               p_cell_number integer, p_reader_rfid text,
                                                               p_reader_fio text, p_state_id integer,
                                                               p_safe_keeper_id uuid, p_login_id integer,
                                                               INOUT p_result integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_owner uuid := (SELECT a.owner_id FROM public.auth_logins a WHERE a.id = p_login_id);
    v_id integer;
BEGIN
    IF p_operation = 1 THEN
        INSERT INTO public.sk_orders (date_created, number, cell_number, reader_rfid, state_id, safe_keeper_id,
                                      reader_fio, login_id)
        SELECT now(), p_number, p_cell_number, p_reader_rfid, p_state_id, p_safe_keeper_id, p_reader_fio, p_login_id
        WHERE public.sk_safe_keeper_owned(p_safe_keeper_id, v_owner)
        RETURNING id INTO v_id;
    ELSIF p_operation = 2 THEN
        UPDATE public.sk_orders o
        SET number = p_number, cell_number = p_cell_number, reader_rfid = p_reader_rfid, reader_fio = p_reader_fio,
            state_id = coalesce(p_state_id, o.state_id), safe_keeper_id = coalesce(p_safe_keeper_id, o.safe_keeper_id)
        WHERE o.id = p_id AND public.sk_safe_keeper_owned(o.safe_keeper_id, v_owner)
          AND public.sk_safe_keeper_owned(coalesce(p_safe_keeper_id, o.safe_keeper_id), v_owner)
        RETURNING o.id INTO v_id;
    ELSIF p_operation = 0 THEN
        DELETE FROM public.sk_orders o
        WHERE o.id = p_id AND public.sk_safe_keeper_owned(o.safe_keeper_id, v_owner)
        RETURNING o.id INTO v_id;
    END IF;
    p_result := coalesce(v_id, p_result);
END
$$;

-- The books of an order of the owner's lockers or vendings.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_order_body_get(p_order_id integer, p_owner_id uuid)
RETURNS TABLE (id integer, date_created timestamp, order_id integer, book_rfid text, book_info text,
               is_verified boolean, date_verified timestamp, is_processed boolean, date_processed timestamp,
               modifier_id integer)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.date_created, b.order_id, b.book_rfid, b.book_info, b.is_verified, b.date_verified, b.is_processed,
           b.date_processed, b.modifier_id
    FROM public.sk_order_bodies b
    JOIN public.sk_orders o ON o.id = b.order_id
    WHERE b.order_id = p_order_id AND public.sk_safe_keeper_owned(o.safe_keeper_id, p_owner_id)
    ORDER BY b.id;
$$;

-- p_operation 1 adds a book to the order p_order_id, 0 deletes the book p_id of that order, only on an
-- order of a locker of the login's owner; the login is written as the modifier.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_order_body_modify(p_operation integer, p_id integer,
                                                                    p_order_id integer, p_book_rfid text,
                                                                    p_book_info text, p_is_verified boolean,
                                                                    p_is_processed boolean, p_login_id integer)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM public.sk_orders o JOIN public.auth_logins a ON a.id = p_login_id
                   WHERE o.id = p_order_id AND public.sk_safe_keeper_owned(o.safe_keeper_id, a.owner_id)) THEN
        RETURN;
    END IF;
    IF p_operation = 1 THEN
        INSERT INTO public.sk_order_bodies (date_created, book_rfid, book_info, is_verified, order_id, date_verified,
                                            is_processed, date_processed, modifier_id)
        VALUES (now(), p_book_rfid, p_book_info, coalesce(p_is_verified, false), p_order_id,
                CASE WHEN p_is_verified THEN now() END, coalesce(p_is_processed, false),
                CASE WHEN p_is_processed THEN now() END, p_login_id);
    ELSIF p_operation = 0 THEN
        DELETE FROM public.sk_order_bodies WHERE id = p_id AND order_id = p_order_id;
    END IF;
END
$$;

-- Marks the book of the order of the owner's locker processed (laid in the cell), with the date. The
-- devices' and the vendings' functions of the same job call this one.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_order_book_processed_set(p_book_rfid text, p_order_id integer,
                                                                           p_owner_id uuid)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.sk_order_bodies b SET is_processed = true, date_processed = now()
    FROM public.sk_orders o
    WHERE b.order_id = p_order_id AND b.book_rfid = p_book_rfid AND o.id = b.order_id
      AND public.sk_safe_keeper_owned(o.safe_keeper_id, p_owner_id);
$$;

-- The reader events (sk_histories), or with p_admin the administrator events (sk_history_masters: the
-- card's RFID, and the name written with the event, else the card's), of the owner's lockers (of one
-- library when p_library_id is given) in the period, searched in locker, event, RFID, name, library
-- and cell, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.sk_histories_get(p_admin boolean, p_owner_id uuid, p_library_id uuid,
                                                   p_date_start timestamp, p_date_end timestamp, p_search_string text,
                                                   p_sort_id integer, p_sort_direction integer,
                                                   p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (date_created timestamp, cell_number integer, safe_keeper_id uuid, safe_keeper_name text,
               event_type_name text, rfid text, fio text, library_id uuid, library_name text, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.date_created, r.cell_number, r.safe_keeper_id, r.safe_keeper_name, r.event_type_name, r.rfid, r.fio,
           r.library_id, r.library_name, (count(*) OVER ())::integer
    FROM (SELECT h.id, h.date_created, h.cell_number, h.safe_keeper_id, s.name AS safe_keeper_name,
                 e.name AS event_type_name, h.rfid, h.fio, s.library_id, l.name AS library_name
          FROM (SELECT x.id, x.date_created, x.cell_number, x.safe_keeper_id, x.event_type_id, x.reader_rfid AS rfid,
                       x.reader_fio AS fio
                FROM public.sk_histories x WHERE NOT p_admin
                UNION ALL
                SELECT x.id, x.date_created, x.cell_number, x.safe_keeper_id, x.event_type_id, m.rfid,
                       coalesce(x.master_rfid_fio, nullif(concat_ws(' ', m.last_name, m.first_name, m.second_name), ''))
                FROM public.sk_history_masters x
                LEFT JOIN public.sk_masters_rfids m ON m.id = x.master_rfid_id
                WHERE p_admin) h
          JOIN public.mon_stations s ON s.id = h.safe_keeper_id
          JOIN public.lib_libraries l ON l.id = s.library_id
          LEFT JOIN public.sk_event_types e ON e.id = h.event_type_id
          WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR s.library_id = p_library_id)
            AND s.station_type_id = 4
            AND (p_date_start IS NULL OR h.date_created::date >= p_date_start::date)
            AND (p_date_end IS NULL OR h.date_created::date <= p_date_end::date)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', s.name, e.name, h.rfid, h.fio, l.name, h.cell_number)
                    ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.cell_number)
                  WHEN 3 THEN rank() OVER (ORDER BY r.safe_keeper_id)
                  WHEN 4 THEN rank() OVER (ORDER BY r.safe_keeper_name)
                  WHEN 5 THEN rank() OVER (ORDER BY r.event_type_name)
                  WHEN 6 THEN rank() OVER (ORDER BY r.rfid)
                  WHEN 7 THEN rank() OVER (ORDER BY r.fio)
                  WHEN 8 THEN rank() OVER (ORDER BY r.library_id)
                  WHEN 9 THEN rank() OVER (ORDER BY r.library_name)
                  ELSE rank() OVER (ORDER BY r.date_created) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

CREATE OR REPLACE FUNCTION public.web_safe_keeper_user_history_get(p_owner_id uuid, p_library_id uuid,
                                                                   p_date_start timestamp, p_date_end timestamp,
                                                                   p_search_string text, p_sort_id integer,
                                                                   p_sort_direction integer, p_rows_on_page integer,
                                                                   p_rows_offset integer)
RETURNS TABLE (date_created timestamp, cell_number integer, safe_keeper_id uuid, safe_keeper_name text,
               event_type_name text, reader_rfid text, reader_fio text, library_id uuid, library_name text,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.sk_histories_get(false, p_owner_id, p_library_id, p_date_start, p_date_end, p_search_string,
                                          p_sort_id, p_sort_direction, p_rows_on_page, p_rows_offset);
$$;

CREATE OR REPLACE FUNCTION public.web_safe_keeper_admin_history_get(p_owner_id uuid, p_library_id uuid,
                                                                    p_date_start timestamp, p_date_end timestamp,
                                                                    p_search_string text, p_sort_id integer,
                                                                    p_sort_direction integer, p_rows_on_page integer,
                                                                    p_rows_offset integer)
RETURNS TABLE (date_created timestamp, cell_number integer, safe_keeper_id uuid, safe_keeper_name text,
               event_type_name text, admin_rfid text, admin_fio text, library_id uuid, library_name text,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.sk_histories_get(true, p_owner_id, p_library_id, p_date_start, p_date_end, p_search_string,
                                          p_sort_id, p_sort_direction, p_rows_on_page, p_rows_offset);
$$;

-- The owner's administrator cards not deleted (only those bound to a locker or vending of station
-- type p_filter_id when given), searched in RFID and names, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_masters_get(p_owner_id uuid, p_search_string text, p_sort_id integer,
                                                              p_filter_id integer, p_sort_direction integer,
                                                              p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, rfid text, last_name text, first_name text, second_name text, date_created timestamp,
               rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT m.id, m.rfid, m.last_name, m.first_name, m.second_name, m.date_created, (count(*) OVER ())::integer
    FROM public.sk_masters_rfids m
    WHERE m.owner_id = p_owner_id AND NOT m.is_deleted
      AND (p_filter_id IS NULL
           OR EXISTS (SELECT 1 FROM public.sk_safekeepers_masters_rfids b
                      JOIN public.mon_stations s ON s.id = b.safe_keeper_id
                      WHERE b.master_rfid_id = m.id AND s.station_type_id = p_filter_id))
      AND (p_search_string IS NULL
           OR concat_ws(' ', m.rfid, m.last_name, m.first_name, m.second_name) ILIKE '%' || p_search_string || '%')
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY m.rfid)
                  WHEN 3 THEN rank() OVER (ORDER BY m.last_name)
                  WHEN 4 THEN rank() OVER (ORDER BY m.first_name)
                  WHEN 5 THEN rank() OVER (ORDER BY m.second_name)
                  WHEN 6 THEN rank() OVER (ORDER BY m.date_created)
                  ELSE rank() OVER (ORDER BY m.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             m.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- p_operation 1 adds a card of the owner, 2 changes and 0 deletes (marks deleted) the owner's card
-- p_id; p_result returns the card's id, unchanged when nothing matched.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_master_modify(p_operation integer, p_id integer, p_rfid text,
                                                                p_first_name text, p_second_name text,
                                                                p_last_name text, p_owner_id uuid,
                                                                INOUT p_result integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    IF p_operation = 1 THEN
        INSERT INTO public.sk_masters_rfids (date_created, rfid, last_name, first_name, second_name, is_deleted, owner_id)
        VALUES (now(), p_rfid, p_last_name, p_first_name, p_second_name, false, p_owner_id)
        RETURNING id INTO v_id;
    ELSIF p_operation IN (0, 2) THEN
        UPDATE public.sk_masters_rfids m
        SET rfid = CASE WHEN p_operation = 2 THEN p_rfid ELSE m.rfid END,
            last_name = CASE WHEN p_operation = 2 THEN p_last_name ELSE m.last_name END,
            first_name = CASE WHEN p_operation = 2 THEN p_first_name ELSE m.first_name END,
            second_name = CASE WHEN p_operation = 2 THEN p_second_name ELSE m.second_name END,
            is_deleted = p_operation = 0
        WHERE m.id = p_id AND m.owner_id = p_owner_id AND NOT m.is_deleted
        RETURNING m.id INTO v_id;
    END IF;
    p_result := coalesce(v_id, p_result);
END
$$;

-- The owner's lockers (vendings with p_station_type_id 7) bound to the card, with the date of binding.
CREATE OR REPLACE FUNCTION public.web_safe_keepers_by_master_id_get(p_owner_id uuid, p_master_id integer,
                                                                    p_station_type_id integer DEFAULT 4)
RETURNS TABLE (id uuid, name text, library_id uuid, library_name text, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT s.id, s.name, s.library_id, l.name, b.date_created
    FROM public.sk_safekeepers_masters_rfids b
    JOIN public.mon_stations s ON s.id = b.safe_keeper_id
    JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE b.master_rfid_id = p_master_id AND l.owner_id = p_owner_id AND s.station_type_id = p_station_type_id
    ORDER BY s.name, s.id;
$$;

-- p_operation 1 binds the owner's card to the owner's locker (or vending) when the card is not deleted;
-- 0 unbinds the card from the owner's locker.
CREATE OR REPLACE FUNCTION public.web_safe_keeper_by_master_modify(p_operation integer, p_safe_keeper_id uuid,
                                                                   p_master_id integer, p_owner_id uuid)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    IF p_operation = 1 THEN
        INSERT INTO public.sk_safekeepers_masters_rfids (master_rfid_id, safe_keeper_id, date_created)
        SELECT m.id, p_safe_keeper_id, now()
        FROM public.sk_masters_rfids m
        WHERE m.id = p_master_id AND m.owner_id = p_owner_id AND NOT m.is_deleted
          AND public.sk_safe_keeper_owned(p_safe_keeper_id, p_owner_id)
        ON CONFLICT (master_rfid_id, safe_keeper_id) DO NOTHING;
    ELSIF p_operation = 0 THEN
        DELETE FROM public.sk_safekeepers_masters_rfids
        WHERE master_rfid_id = p_master_id AND safe_keeper_id = p_safe_keeper_id
          AND public.sk_safe_keeper_owned(p_safe_keeper_id, p_owner_id);
    END IF;
END
$$;
