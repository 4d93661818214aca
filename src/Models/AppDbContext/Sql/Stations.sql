-- Self-service stations (mon_stations, types mon_station_types), their events
-- (mon_stations_event_histories), alive pings (mon_stations_monitorings) and banners
-- (mon_stations_banners, shown on the stations of mon_stations_banners_tasks).
-- Periods are whole days: p_date_start and p_date_end are inclusive, null is open.
--
-- The statistics count these events (mon_events ids, as the stations send them; an event's count
-- is how many operations it stands for, 1 when null):
--   1 session started, 2 session ended (its pair_id is the row of the session's start),
--   3 reader signed in, 4 reader refused, 5 book issued, 6 book returned, 7 loan renewed,
--   8 receipt printed, 9 book rated, 10 book put in.

CREATE OR REPLACE FUNCTION public.web_stations_types_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.mon_station_types t ORDER BY t.id;
$$;

CREATE OR REPLACE FUNCTION public.web_stations_get(p_library_id uuid, p_owner_id uuid)
RETURNS TABLE (id uuid, name text, sn text, station_type_id integer, station_type_name text, library_id uuid,
               library_name text, ip text, coordinates text, last_update timestamp, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT s.id, s.name, s.sn, s.station_type_id, t.name, s.library_id, l.name, s.ip, s.coordinates, s.last_update,
           s.date_created
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    LEFT JOIN public.mon_station_types t ON t.id = s.station_type_id
    WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR s.library_id = p_library_id)
    ORDER BY s.name, s.id;
$$;

-- Renames the owner's station and moves it to another library of the owner (kept when p_library_id is null).
CREATE OR REPLACE FUNCTION public.web_station_modify(p_id uuid, p_name text, p_library_id uuid, p_owner_id uuid)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.mon_stations s SET name = p_name, library_id = coalesce(p_library_id, s.library_id)
    FROM public.lib_libraries l
    WHERE s.id = p_id AND l.id = s.library_id AND l.owner_id = p_owner_id
      AND (p_library_id IS NULL
           OR EXISTS (SELECT 1 FROM public.lib_libraries t WHERE t.id = p_library_id AND t.owner_id = p_owner_id));
$$;

CREATE OR REPLACE FUNCTION public.web_station_stats_get(p_station_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                         p_date_end timestamp)
RETURNS TABLE (avg_session_duration_sec double precision, session_count integer, readers_count integer,
               reader_decline_count integer, reader_account_count integer, book_borrow_count integer,
               book_return_count integer, book_renew_count integer, print_count integer, rate_count integer,
               books_put_count integer, avg_book_borrow_count_day double precision,
               avg_book_return_count_day double precision, avg_readers_count_day double precision,
               avg_books_put_day double precision, avg_rate_count_day double precision,
               renew_count_by_account_percent double precision, print_count_by_session_percent double precision,
               login_success_percent double precision)
LANGUAGE sql STABLE AS $$
    WITH e AS (
        SELECT h.*, coalesce(h.count, 1) AS n
        FROM public.mon_stations_event_histories h
        JOIN public.mon_stations s ON s.id = h.station_id
        JOIN public.lib_libraries l ON l.id = s.library_id
        WHERE h.station_id = p_station_id AND l.owner_id = p_owner_id
          AND (p_date_start IS NULL OR h.date_event::date >= p_date_start::date)
          AND (p_date_end IS NULL OR h.date_event::date <= p_date_end::date)
    ), c AS (
        SELECT (SELECT avg(extract(epoch FROM ended.date_event - started.date_event))
                FROM e ended JOIN public.mon_stations_event_histories started ON started.id = ended.pair_id
                WHERE ended.event_id = 2)::double precision AS avg_session,
               coalesce(sum(n) FILTER (WHERE event_id = 1), 0) AS sessions,
               count(DISTINCT user_code) FILTER (WHERE event_id = 3) AS readers,
               coalesce(sum(n) FILTER (WHERE event_id = 3), 0) AS logins,
               coalesce(sum(n) FILTER (WHERE event_id = 4), 0) AS declines,
               count(DISTINCT user_code) AS accounts,
               coalesce(sum(n) FILTER (WHERE event_id = 5), 0) AS borrows,
               coalesce(sum(n) FILTER (WHERE event_id = 6), 0) AS returns,
               coalesce(sum(n) FILTER (WHERE event_id = 7), 0) AS renews,
               coalesce(sum(n) FILTER (WHERE event_id = 8), 0) AS prints,
               coalesce(sum(n) FILTER (WHERE event_id = 9), 0) AS rates,
               coalesce(sum(n) FILTER (WHERE event_id = 10), 0) AS puts,
               greatest(1, coalesce(p_date_end::date, max(date_event)::date)
                           - coalesce(p_date_start::date, min(date_event)::date) + 1)::double precision AS days
        FROM e
    )
    SELECT avg_session, sessions::integer, readers::integer, declines::integer, accounts::integer, borrows::integer,
           returns::integer, renews::integer, prints::integer, rates::integer, puts::integer,
           borrows / days, returns / days, readers / days, puts / days, rates / days,
           CASE WHEN accounts > 0 THEN 100.0 * renews / accounts END,
           CASE WHEN sessions > 0 THEN 100.0 * prints / sessions END,
           CASE WHEN logins + declines > 0 THEN 100.0 * logins / (logins + declines) END
    FROM c;
$$;

-- The events of the owner's stations (of one library when p_library_id is given), searched in
-- station, event, reader code and message, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_stations_history_get(p_library_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                           p_date_end timestamp, p_search_string text,
                                                           p_sort_id integer, p_sort_direction integer,
                                                           p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, station_id uuid, station_name text, date_event timestamp, event_id integer, event_name text,
               user_code text, message text, count integer, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT h.id, h.station_id, s.name AS station_name, h.date_event, h.event_id, e.name AS event_name,
                 h.user_code, h.message, h.count
          FROM public.mon_stations_event_histories h
          JOIN public.mon_stations s ON s.id = h.station_id
          JOIN public.lib_libraries l ON l.id = s.library_id
          LEFT JOIN public.mon_events e ON e.id = h.event_id
          WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR s.library_id = p_library_id)
            AND (p_date_start IS NULL OR h.date_event::date >= p_date_start::date)
            AND (p_date_end IS NULL OR h.date_event::date <= p_date_end::date)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', s.name, e.name, h.user_code, h.message) ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.station_id)
                  WHEN 3 THEN rank() OVER (ORDER BY r.station_name)
                  WHEN 4 THEN rank() OVER (ORDER BY r.date_event)
                  WHEN 5 THEN rank() OVER (ORDER BY r.event_id)
                  WHEN 6 THEN rank() OVER (ORDER BY r.event_name)
                  WHEN 7 THEN rank() OVER (ORDER BY r.user_code)
                  WHEN 8 THEN rank() OVER (ORDER BY r.message)
                  WHEN 9 THEN rank() OVER (ORDER BY r.count)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The banners of the owner's logins that are not deleted.
CREATE OR REPLACE FUNCTION public.web_station_banners_get(p_owner_id uuid)
RETURNS TABLE (id integer, name text, date_created timestamp, period_from timestamp, period_to timestamp,
               "interval" integer, image bytea, login_id integer, is_deleted boolean, login_name text,
               is_enabled boolean)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.name, b.date_created, b.period_from, b.period_to, b.interval, b.image, b.login_id, b.is_deleted,
           a.login, b.is_enabled
    FROM public.mon_stations_banners b
    JOIN public.auth_logins a ON a.id = b.login_id
    WHERE a.owner_id = p_owner_id AND NOT b.is_deleted
    ORDER BY b.id;
$$;

CREATE OR REPLACE FUNCTION public.web_stations_by_banner_id_get(p_banner_id integer, p_owner_id uuid)
RETURNS TABLE (station_id uuid, station_name text, library_id uuid, library_name text, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT s.id, s.name, s.library_id, l.name, t.date_created
    FROM public.mon_stations_banners_tasks t
    JOIN public.mon_stations s ON s.id = t.station_id
    JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE t.banner_id = p_banner_id AND t.owner_id = p_owner_id
    ORDER BY s.name, s.id;
$$;

-- p_operation 1 adds a banner of p_login_id, 2 edits and 0 deletes (marks deleted) the banner p_id
-- of a login of the same owner; p_new_id returns the banner's id, null when none was written.
CREATE OR REPLACE FUNCTION public.web_station_banner_modify(p_id integer, p_name text, p_period_from timestamp,
                                                            p_period_to timestamp, p_interval integer, p_image bytea,
                                                            p_is_deleted boolean, p_is_enabled boolean,
                                                            p_login_id integer, p_operation integer,
                                                            INOUT p_new_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_operation = 1 THEN
        INSERT INTO public.mon_stations_banners (name, date_created, period_from, period_to, interval, image,
                                                 is_deleted, login_id, is_enabled)
        VALUES (p_name, now(), p_period_from, p_period_to, coalesce(p_interval, 0), p_image,
                coalesce(p_is_deleted, false), p_login_id, coalesce(p_is_enabled, false))
        RETURNING id INTO p_new_id;
    ELSIF p_operation IN (0, 2) THEN
        UPDATE public.mon_stations_banners b
        SET name = CASE WHEN p_operation = 2 THEN p_name ELSE b.name END,
            period_from = CASE WHEN p_operation = 2 THEN p_period_from ELSE b.period_from END,
            period_to = CASE WHEN p_operation = 2 THEN p_period_to ELSE b.period_to END,
            interval = CASE WHEN p_operation = 2 THEN coalesce(p_interval, 0) ELSE b.interval END,
            image = CASE WHEN p_operation = 2 THEN p_image ELSE b.image END,
            is_enabled = CASE WHEN p_operation = 2 THEN coalesce(p_is_enabled, false) ELSE b.is_enabled END,
            is_deleted = b.is_deleted OR p_operation = 0
        WHERE b.id = p_id
          AND EXISTS (SELECT 1 FROM public.auth_logins a JOIN public.auth_logins c ON c.owner_id = a.owner_id
                      WHERE a.id = p_login_id AND c.id = b.login_id)
        RETURNING b.id INTO p_new_id;
    END IF;
END
$$;

-- Shows (p_attach true) or stops showing the owner's banner on the owner's station.
CREATE OR REPLACE FUNCTION public.web_station_to_banner_attach(p_banner_id integer, p_station_id uuid, p_owner_id uuid,
                                                               p_attach boolean)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    IF p_attach THEN
        INSERT INTO public.mon_stations_banners_tasks (banner_id, station_id, date_created, owner_id)
        SELECT b.id, s.id, now(), p_owner_id
        FROM public.mon_stations_banners b
        JOIN public.auth_logins a ON a.id = b.login_id
        CROSS JOIN public.mon_stations s
        JOIN public.lib_libraries l ON l.id = s.library_id
        WHERE b.id = p_banner_id AND a.owner_id = p_owner_id AND s.id = p_station_id AND l.owner_id = p_owner_id
        ON CONFLICT (banner_id, station_id) DO NOTHING;
    ELSE
        DELETE FROM public.mon_stations_banners_tasks
        WHERE banner_id = p_banner_id AND station_id = p_station_id AND owner_id = p_owner_id;
    END IF;
END
$$;

-- The events of the owner's station, narrowed to an event type by p_filter_id, searched in event,
-- reader code and message, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_station_monitoring_get(p_station_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                             p_date_end timestamp, p_search_string text,
                                                             p_sort_id integer, p_filter_id integer,
                                                             p_sort_direction integer, p_rows_on_page integer,
                                                             p_rows_offset integer)
RETURNS TABLE (id integer, station_id uuid, date_event timestamp, event_id integer, event_name text,
               event_type_id integer, event_type_name text, message text, count integer, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT h.id, h.station_id, h.date_event, h.event_id, e.name AS event_name, e.event_type_id,
                 t.name AS event_type_name, h.message, h.count
          FROM public.mon_stations_event_histories h
          JOIN public.mon_stations s ON s.id = h.station_id
          JOIN public.lib_libraries l ON l.id = s.library_id
          LEFT JOIN public.mon_events e ON e.id = h.event_id
          LEFT JOIN public.mon_event_types t ON t.id = e.event_type_id
          WHERE h.station_id = p_station_id AND l.owner_id = p_owner_id
            AND (p_filter_id IS NULL OR e.event_type_id = p_filter_id)
            AND (p_date_start IS NULL OR h.date_event::date >= p_date_start::date)
            AND (p_date_end IS NULL OR h.date_event::date <= p_date_end::date)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', e.name, h.user_code, h.message) ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.station_id)
                  WHEN 3 THEN rank() OVER (ORDER BY r.date_event)
                  WHEN 4 THEN rank() OVER (ORDER BY r.event_id)
                  WHEN 5 THEN rank() OVER (ORDER BY r.event_name)
                  WHEN 6 THEN rank() OVER (ORDER BY r.event_type_id)
                  WHEN 7 THEN rank() OVER (ORDER BY r.event_type_name)
                  WHEN 8 THEN rank() OVER (ORDER BY r.message)
                  WHEN 9 THEN rank() OVER (ORDER BY r.count)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The alive pings of the owner's stations (one station when p_station_id is given) on the day of
-- p_date (today when null).
CREATE OR REPLACE FUNCTION public.web_station_alive_monitoring_get(p_owner_id uuid, p_station_id uuid, p_date timestamp)
RETURNS TABLE (id integer, station_id uuid, station_name text, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT m.id, m.station_id, s.name, m.date_created
    FROM public.mon_stations_monitorings m
    JOIN public.mon_stations s ON s.id = m.station_id
    JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE l.owner_id = p_owner_id AND (p_station_id IS NULL OR m.station_id = p_station_id)
      AND m.date_created::date = coalesce(p_date, now())::date
    ORDER BY m.date_created, m.id;
$$;
