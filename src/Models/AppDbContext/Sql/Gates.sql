-- Gates (mon_gates, their visitor counter in mon_mono_gate_count_devices), their alarms
-- (mon_gates_eas), visitor counters (mon_gates_counters) and events (mon_gates_event_histories).
-- Periods are whole days: p_date_start and p_date_end are inclusive, null is open.

-- The gate types, each with its configuration types.
CREATE OR REPLACE FUNCTION public.web_gates_types_get()
RETURNS TABLE (type_id integer, type_name text, config_type_id integer, config_type_name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name, c.id, c.name
    FROM public.mon_gate_types t
    LEFT JOIN public.mon_gate_cfg_types c ON c.type_id = t.id
    ORDER BY t.id, c.id;
$$;

CREATE OR REPLACE FUNCTION public.web_gates_get(p_library_id uuid, p_owner_id uuid)
RETURNS TABLE (id uuid, name text, ip_address text, ip_port integer, type_id integer, type_name text,
               config_type_id integer, config_type_name text, library_id uuid, library_name text,
               last_update timestamp, counter_name text, counter_ip_address text, counter_ip_port integer)
LANGUAGE sql STABLE AS $$
    SELECT g.id, g.name, g.ip, g.port, g.type_id, t.name, g.cfg_type_id, c.name, g.library_id, l.name,
           g.last_update, d.name, d.ip, d.port
    FROM public.mon_gates g
    JOIN public.lib_libraries l ON l.id = g.library_id
    LEFT JOIN public.mon_gate_types t ON t.id = g.type_id
    LEFT JOIN public.mon_gate_cfg_types c ON c.id = g.cfg_type_id
    LEFT JOIN LATERAL (SELECT x.name, x.ip, x.port FROM public.mon_mono_gate_count_devices x
                       WHERE x.gate_id = g.id ORDER BY x.date_created DESC LIMIT 1) d ON true
    WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR g.library_id = p_library_id)
    ORDER BY g.name, g.id;
$$;

-- p_id null adds a gate, else edits it, in the libraries of owner p_owner_id only; the visitor counter
-- of the gate is written with it.
CREATE OR REPLACE FUNCTION public.web_gate_modify(p_id uuid, p_name text, p_ip_address text, p_ip_port integer,
                                                  p_type_id integer, p_config_type_id integer, p_library_id uuid,
                                                  p_owner_id uuid, p_counter_name text, p_counter_ip_address text,
                                                  p_counter_ip_port integer)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_id uuid := p_id;
BEGIN
    IF v_id IS NULL THEN
        v_id := gen_random_uuid();
        INSERT INTO public.mon_gates (id, name, ip, port, type_id, cfg_type_id, library_id, date_created)
        SELECT v_id, p_name, p_ip_address, p_ip_port, p_type_id, p_config_type_id, l.id, now()
        FROM public.lib_libraries l WHERE l.id = p_library_id AND l.owner_id = p_owner_id;
        IF NOT FOUND THEN RETURN; END IF;
    ELSE
        UPDATE public.mon_gates
        SET name = p_name, ip = p_ip_address, port = p_ip_port, type_id = p_type_id, cfg_type_id = p_config_type_id,
            library_id = p_library_id
        WHERE id = v_id AND library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
          AND p_library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id);
        IF NOT FOUND THEN RETURN; END IF;
    END IF;

    UPDATE public.mon_mono_gate_count_devices
    SET name = p_counter_name, ip = p_counter_ip_address, port = coalesce(p_counter_ip_port, 0)
    WHERE gate_id = v_id;
    IF NOT FOUND AND (p_counter_name IS NOT NULL OR p_counter_ip_address IS NOT NULL) THEN
        INSERT INTO public.mon_mono_gate_count_devices (id, name, ip, port, gate_id, date_created)
        VALUES (gen_random_uuid(), p_counter_name, p_counter_ip_address, coalesce(p_counter_ip_port, 0), v_id, now());
    END IF;
END
$$;

-- Alarms of the gate (of owner p_owner_id) per day.
CREATE OR REPLACE FUNCTION public.web_gate_alarms_get(p_gate_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                      p_date_end timestamp)
RETURNS TABLE (date timestamp, alarms_count integer)
LANGUAGE sql STABLE AS $$
    SELECT date_trunc('day', e.date_value), count(*)::integer
    FROM public.mon_gates_eas e
    JOIN public.mon_gates g ON g.id = e.gate_id
    JOIN public.lib_libraries l ON l.id = g.library_id AND l.owner_id = p_owner_id
    WHERE e.gate_id = p_gate_id
      AND (p_date_start IS NULL OR e.date_value::date >= p_date_start::date)
      AND (p_date_end IS NULL OR e.date_value::date <= p_date_end::date)
    GROUP BY 1
    ORDER BY 1;
$$;

-- Visitors in and out of the gate (of owner p_owner_id) per day.
CREATE OR REPLACE FUNCTION public.web_gate_counters_get(p_gate_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                        p_date_end timestamp)
RETURNS TABLE (date timestamp, value_in integer, value_out integer)
LANGUAGE sql STABLE AS $$
    SELECT date_trunc('day', c.date_value), coalesce(sum(c.value_in), 0)::integer, coalesce(sum(c.value_out), 0)::integer
    FROM public.mon_gates_counters c
    JOIN public.mon_gates g ON g.id = c.gate_id
    JOIN public.lib_libraries l ON l.id = g.library_id AND l.owner_id = p_owner_id
    WHERE c.gate_id = p_gate_id
      AND (p_date_start IS NULL OR c.date_value::date >= p_date_start::date)
      AND (p_date_end IS NULL OR c.date_value::date <= p_date_end::date)
    GROUP BY 1
    ORDER BY 1;
$$;

-- The alarms of the gate (of owner p_owner_id) one by one, with the catalogue book whose code the
-- alarm's tag carries (in the gate's library), searched in tag and book, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_gate_history_get(p_gate_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                       p_date_end timestamp, p_search_string text, p_sort_id integer,
                                                       p_sort_direction integer, p_rows_on_page integer,
                                                       p_rows_offset integer)
RETURNS TABLE (id bigint, gate_id uuid, date_value timestamp, uid text, book_name text, book_code text,
               is_book integer, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT e.id::bigint AS id, e.gate_id, e.date_value, e.uid, b.book_name, coalesce(b.book_code, e.uid) AS book_code,
                 coalesce(b.is_book, 0) AS is_book
          FROM public.mon_gates_eas e
          JOIN public.mon_gates g ON g.id = e.gate_id
          JOIN public.lib_libraries l ON l.id = g.library_id AND l.owner_id = p_owner_id
          LEFT JOIN LATERAL (SELECT x.book_name, x.book_code, x.is_book FROM public.lib_books x
                             WHERE x.library_id = g.library_id AND x.book_code = e.uid
                             ORDER BY x.id LIMIT 1) b ON true
          WHERE e.gate_id = p_gate_id
            AND (p_date_start IS NULL OR e.date_value::date >= p_date_start::date)
            AND (p_date_end IS NULL OR e.date_value::date <= p_date_end::date)
            AND (p_search_string IS NULL
                 OR concat_ws(' ', e.uid, b.book_name) ILIKE '%' || p_search_string || '%')) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.gate_id)
                  WHEN 3 THEN rank() OVER (ORDER BY r.date_value)
                  WHEN 4 THEN rank() OVER (ORDER BY r.uid)
                  WHEN 5 THEN rank() OVER (ORDER BY r.book_name)
                  WHEN 6 THEN rank() OVER (ORDER BY r.book_code)
                  WHEN 7 THEN rank() OVER (ORDER BY r.is_book)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The events of the gate (of owner p_owner_id), narrowed to an event type by p_filter_id, sorted by
-- result column and paged.
CREATE OR REPLACE FUNCTION public.web_gate_monitoring_get(p_gate_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                          p_date_end timestamp, p_sort_id integer, p_filter_id integer,
                                                          p_sort_direction integer, p_rows_on_page integer,
                                                          p_rows_offset integer)
RETURNS TABLE (id integer, gate_id uuid, date_event timestamp, event_id integer, event_name text,
               event_type_id integer, event_type_name text, count integer, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT h.id, h.gate_id, h.date_value AS date_event, h.event_id, e.name AS event_name,
                 e.event_type_id, t.name AS event_type_name, h.count
          FROM public.mon_gates_event_histories h
          JOIN public.mon_gates g ON g.id = h.gate_id
          JOIN public.lib_libraries l ON l.id = g.library_id AND l.owner_id = p_owner_id
          LEFT JOIN public.mon_events e ON e.id = h.event_id
          LEFT JOIN public.mon_event_types t ON t.id = e.event_type_id
          WHERE h.gate_id = p_gate_id
            AND (p_filter_id IS NULL OR e.event_type_id = p_filter_id)
            AND (p_date_start IS NULL OR h.date_value::date >= p_date_start::date)
            AND (p_date_end IS NULL OR h.date_value::date <= p_date_end::date)) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.gate_id)
                  WHEN 3 THEN rank() OVER (ORDER BY r.date_event)
                  WHEN 4 THEN rank() OVER (ORDER BY r.event_id)
                  WHEN 5 THEN rank() OVER (ORDER BY r.event_name)
                  WHEN 6 THEN rank() OVER (ORDER BY r.event_type_id)
                  WHEN 7 THEN rank() OVER (ORDER BY r.event_type_name)
                  WHEN 8 THEN rank() OVER (ORDER BY r.count)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;
